/// <summary>
/// Records the module (screen) the player is in and whether ads may show there.
/// </summary>
public class ModuleManager
{
	private static ModuleManager m_instance;

	public static ModuleManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new ModuleManager();
			}
			return m_instance;
		}
	}

	public string currentModule;
	public bool showAds;

	public void EnterModule(string module, bool showAds)
	{
		currentModule = module;
		this.showAds = showAds;
	}
}
