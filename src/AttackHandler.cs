using UnityEngine;

/// <summary>
/// The object that deals an attack's hits.
/// </summary>
public class AttackHandler : MonoBehaviour
{
}
