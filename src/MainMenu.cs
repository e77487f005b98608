using UnityEngine;

/// <summary>
/// InfoSettings finds this as admApple; nothing of it is called yet.
/// </summary>
public class MainMenu : MonoBehaviour
{
}
