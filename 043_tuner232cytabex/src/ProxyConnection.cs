namespace tuner_232_cytabex {
    /// <summary>
    /// Connection IDs for proxy bindings
    /// </summary>
    internal enum ProxyConnection {
        /// <summary>
        /// Binding ID linking this driver to its tuner proxy connection.
        /// </summary>
        TUNER = 5001
    }
}
