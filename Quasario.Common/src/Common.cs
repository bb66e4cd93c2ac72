using System;

namespace Quasario.Common
{
	/// <summary>
	/// The binding type of a driver connection, numbered as the controller's binding types
	/// (control 1, proxy 2, network 4, video 5, audio 6, room control 7), and the kinds of
	/// audio/video connection a driver defines. Spellings of one meaning share a value.
	/// </summary>
	public enum ConnectionType
	{
		None = 0,
		Control = 1,
		CONTROL = Control,
		Proxy = 2,
		PROXY = Proxy,
		AUDIO_VIDEO = Proxy,
		Network = 4,
		Video = 5,
		VIDEO = Video,
		AudioVideo = Video,
		Audio = 6,
		AUDIO = Audio,
		RoomControl = 7,
		INPUT_SELECTION = RoomControl,
		COAX = 8,
		Other = 9,
		CustomizedSingle = 10,
		/// <summary>Any input: GetInputs(Input) gives every consuming connection.</summary>
		Input = 11
	}

	/// <summary>Capability names shared by drivers (used through ToString()).</summary>
	public enum Capability
	{
		button_count
	}

	/// <summary>
	/// How a conditional compares the device's value with its parameter: EQUAL, NOT_EQUAL,
	/// LESS_THAN, GREATER_THAN, LESS_THAN_OR_EQUAL or GREATER_THAN_OR_EQUAL.
	/// </summary>
	public class ConditionLogic
	{
		private string m_logic;

		public ConditionLogic(string logic)
		{
			m_logic = logic;
		}

		public override string ToString()
		{
			return m_logic;
		}
	}
}
