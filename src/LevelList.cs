/// <summary>
/// Levels told apart by number. The tutorial is not one of the selectable GameScene0-9, so every
/// selectable level keeps the offer to continue.
/// </summary>
public enum LevelList
{
	TUTORIAL = 10
}
