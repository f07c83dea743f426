/*
 * Declares a MiniGame subclass that adds no members of its own.
 */
using UnityEngine;

public class Number_21_1:MiniGame {
}
