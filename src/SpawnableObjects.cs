/// <summary>
/// The ids SpawnItem takes, in the order of DropBomb's chances.
/// </summary>
public enum SpawnableObjects
{
    goodBrick = 0,
    badBrick,
    badAlien,
    goodAlien
}
