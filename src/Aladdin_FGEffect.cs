using UnityEngine;

/// <summary>
/// The free game's effects; the registry holds it and no script calls it.
/// </summary>
public class Aladdin_FGEffect : MonoBehaviour
{
}
