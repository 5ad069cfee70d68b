/// <summary>
/// Views of the first scene, in the order of ViewManager's name list.
/// </summary>
public enum ViewIndex {
	TopView,
	StageSelectView,
	LevelSelectView,
	Howto,
	ReviewView,
	PopupView,
}
