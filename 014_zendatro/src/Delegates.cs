namespace zendatro
{
	/// <summary>The template picked in the navigation list (a NavigationControl.NavListItem).</summary>
	public delegate void TemplateSelectionChangedHandler(object item);

	/// <summary>A template was added, removed or saved.</summary>
	public delegate void TemplateChangedHandler();

	/// <summary>The driver holds no template.</summary>
	public delegate void TemplateListChangedHandler();
}
