using UnityEngine;

/// <summary>
/// Marks the field of a scene without serial activation; sounds are parented to it.
/// </summary>
public class FieldEventHandlerNoSerial : MonoBehaviour
{
}
