using UnityEngine;

/// <summary>
/// Selectgun keeps a field of this type and never uses it.
/// </summary>
public class PlayerController : MonoBehaviour
{
}
