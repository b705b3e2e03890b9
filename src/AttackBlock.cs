/// <summary>
/// Description of one attack: what it does to the ones it hits.
/// </summary>
[System.Serializable]
public class AttackBlock
{
}
