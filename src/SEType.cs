/// <summary>
/// Sound effect kinds, as indexes into SoundManager.seClipArray.
/// </summary>
public enum SEType {
}
