namespace Quasario.Designer.Controls
{
	/// <summary>
	/// A GradientPanel is drawn as a header or as a sub header. The parts name the two looks in
	/// many ways; each name is an alias of the look it is used for.
	/// </summary>
	public enum GradientPanelType
	{
		Header,
		NotSet = Header, Primary = Header, PrimaryHeader = Header, Horizontal = Header, Form = Header,
		ForegroundGradient = Header, ClassicControl = Header, NormalWithText = Header, BrightBlue = Header,
		Light = Header, Listitem = Header, NonIndexedRow = Header, Blue = Header, BlueDarkToLight = Header,
		SilverToWhite = Header, SubtleGray = Header,

		SubHeader,
		Secondary = SubHeader, SubTitleBar = SubHeader, CaptionBar = SubHeader, Plain = SubHeader,
		Medium = SubHeader, HorizontalMirrored = SubHeader, ListHeader = SubHeader, Normal = SubHeader,
		DarkStyle = SubHeader, PropertyGrid_Commands = SubHeader, RowHeader = SubHeader, Tab = SubHeader
	}
}
