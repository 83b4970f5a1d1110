// The Menu scene (index 1) and the Loading scene.
using UnityEngine;

public static partial class Scenes
{
	static void Menu()
	{
	}

	static void Loading()
	{
	}
}
