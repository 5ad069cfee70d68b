/// <summary>
/// Scene indexes of the build.
/// </summary>
public enum Define {
	SCENE_MAIN = 1,
}
