/*
 * The puzzle game's state and its callbacks.
 */
namespace GAME
{
	public enum GAME_STATUS
	{
		Ready,
		Play,
		Pause,
		GameOver
	}

	public delegate void EventFunction();

	public delegate void BlockEventFunction(Block block);
}
