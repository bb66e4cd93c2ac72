/*
 * Entry value kinds and tab placement; implicit numbering makes String and Middle zero defaults.
 */
using System;
using System.Data.SqlTypes;
using System.Data.SqlClient;

namespace Quasario.Client
{
	public enum ProjectInfoEntryType
	{
		String,
		Text,
		Int,
		Float,
	}

	public enum ProjectInfoTabPosition
	{
		Middle,
		First,
		Last,
	}
}
