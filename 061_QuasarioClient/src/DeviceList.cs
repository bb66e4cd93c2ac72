namespace Quasario.Client {
	public class DeviceList : SystemItemList {
        /// <summary>
        /// Returns the <see cref="Quasario.Client.Device"/>  at the specified 0-based index.
        /// </summary>
        public new Device this[int index] {
			get { 
				Device device;
				// Locks the list itself, matching the lock taken by Add and Remove.
				lock( this ) {
					device = (Device)this.List[index];
				}
				return device; 
			}
		}
	}
}
