/// <summary>
/// A view that GameSceneController shows for one GameState: Init runs on entering the state and
/// GameUpdate every frame while it lasts.
/// </summary>
public interface IGameStateView {
	void Init(object param);
	void GameUpdate();
}
