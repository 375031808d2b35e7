/*
 * Component storing one integer, rotationIdx, on its GameObject.
 */
using UnityEngine;

public class VertexData : MonoBehaviour
{
    public int rotationIdx;
}
