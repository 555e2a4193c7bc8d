// The round's scene "sss", built in code as the editor's scene holds it.
using UnityEngine;

public static partial class Scenes
{
    static void Round()
    {
    }
}
