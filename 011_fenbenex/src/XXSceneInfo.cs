/*
 * Holds one scene's ID and name, fixed at construction, with volume settings that can be changed
 * later and start as false and 0.
 */
namespace fenbenex
{
	/// <summary>
	/// Summary description for XXSceneInfo.
	/// </summary>
	public class XXSceneInfo
	{
		private const int c_DefaultInitialVolume = 0;

		private bool m_UsesDiscreteVolumes;
		private int m_InitialVolume;
		private int m_CurrentVolume;
		/// <summary>
		/// Readonly, so ID and name can be set only in the constructor.
		/// </summary>
		readonly private int m_SceneID;
		readonly private string m_SceneName = "";

		public XXSceneInfo(int NewSceneID, string NewSceneName)
		{
			m_SceneID = NewSceneID;
			m_SceneName = NewSceneName;
		}
				
		public bool UsesDiscreteVolumes
		{
			get {return m_UsesDiscreteVolumes;}
			set {m_UsesDiscreteVolumes = value;}
		}
		
		public int InitialVolume
		{
			get {return m_InitialVolume;}
			set {m_InitialVolume = value;}
		}
		
		public int CurrentVolume
		{
			get {return m_CurrentVolume;}
			set {m_CurrentVolume = value;}
		}
		
		public int SceneID
		{
			get {return m_SceneID;}
		}
		
		public string SceneName
		{
			get {return m_SceneName;}
		}
	}
}
