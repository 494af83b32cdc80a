/// <summary>
/// The keys of GMessenger's handler chains, one for each kind of game event.
/// </summary>
public enum GameEvent
{
	Null,
	Pause,
	UnPause,
	TutorKeyDown,
	TutorialEnd,
	FruitSwapped,
	FruitActed,
	FruitConquered,
	FruitDestroyed
}
