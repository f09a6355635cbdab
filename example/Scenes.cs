/// <summary>
/// Registers every scene builder with the host: the menu scenes and the two level maps.
/// </summary>
public static class Scenes
{
	public static void RegisterAll()
	{
		MenuScenes.Register();
		LevelScene.Register();
	}
}
