namespace Quasario.Designer.AccessControl
{
	/// <summary>
	/// Summary description for NavSelectionChangedHandler.
	/// </summary>
    internal delegate void NavSelectionChangedHandler(object item);
}
