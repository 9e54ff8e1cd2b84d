/*
 * Holds fixed string keys, static game-state flags, counters and a spawn position shared through
 * the class, plus two lists that belong to each instance. ResetValue sets every changeable static
 * field back to the value its declaration gives, so state starts over the same way each time. The
 * const keys and the two instance lists are left as they are.
 */
using UnityEngine;
using System.Collections.Generic;

public class Constant : MonoBehaviour
{
    public const string soundKey = "soundKey";
    public const string levelKey = "levelKey";
    public const string cls_num1 = "cls_num1";
    public const string cls_num2 = "cls_num2";
    public const string cls_num3 = "cls_num3";
    public const string cls_num4 = "cls_num4";
    public const string cls_num5 = "cls_num5";
    public const string cls_num6 = "cls_num6";
    public const string cls_num7 = "cls_num7";
    public const string time_num1 = "time_num1";
    public const string time_num2 = "time_num2";
    public const string time_num3 = "time_num3";
    public const string time_num4 = "time_num4";
    public const string time_num5 = "time_num5";
    public const string time_num6 = "time_num6";
    public const string time_num7 = "time_num7";

    public static bool isGameStart;
    public static bool isGameOver;
    public static bool isLeafFinish;
    public static int numJump;
    public static int numJumpOnFinish;
    public static int checkOnceClick;
    //The second good leaf is the first one to jump on
    public static int indexOfLeaf = 1;
    //Position of the top row of leaves at the start of MainPlay
    public static float spawnerXPos = 0f;
    public static float spawnerYPos = 3.75f;

    public List<GameObject> leafSpawner = new List<GameObject>();
    public List<bool> stageOfLeaf = new List<bool>();

    /// <summary>
    /// A static field added above needs a matching line here, or it keeps its old value through a
    /// reset.
    /// </summary>
    public static void ResetValue()
    {
        isGameStart = false;
        isGameOver = false;
        isLeafFinish = false;
        numJump = 0;
        numJumpOnFinish = 0;
        checkOnceClick = 0;
        indexOfLeaf = 1;
        spawnerXPos = 0f;
        spawnerYPos = 3.75f;
    }
}
