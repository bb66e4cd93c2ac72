/*
 * Variable kinds with explicit, non-sequential values; uppercase and VARIABLE_ names are aliases,
 * e.g. VARIABLE_DEVICEID is 14.
 */
using System;
using log4net;

namespace Quasario.Client
{
	public enum VariableType
	{
		String = 1,
		Number = 2,
		Boolean = 4,
		Media = 10,
		Device = 14,
		Float = 3,
		EnterableList = 5,
		Image = 6,
		STRING = String,
		BOOLEAN = Boolean,
		VARIABLE_STRING = String,
		VARIABLE_NUMBER = Number,
		VARIABLE_BOOL = Boolean,
		VARIABLE_DEVICEID = Device,
	}
}
