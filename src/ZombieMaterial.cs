using UnityEngine;

/// <summary>
/// Marks a zombie's skin; MyRagdoll dissolves the material of its renderer.
/// </summary>
public class ZombieMaterial : MonoBehaviour {
}
