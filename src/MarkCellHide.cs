/*
 * Declares an empty MonoBehaviour component that has no fields or methods.
 */
using UnityEngine;

public class MarkCellHide : MonoBehaviour
{ 

}
