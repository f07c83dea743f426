/*
 * Empty marker attribute placed on level-name string fields, such as ExampleGameScene.nextLevel.
 */
using UnityEngine;

public class LevelAttribute : PropertyAttribute
{
}
