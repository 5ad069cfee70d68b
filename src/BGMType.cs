/// <summary>
/// BGM kinds, as indexes into SoundManager.bgmClipArray.
/// </summary>
public enum BGMType {
}
