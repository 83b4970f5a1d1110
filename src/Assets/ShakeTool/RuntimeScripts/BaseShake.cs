/*
 * Declares nothing of its own, so it behaves as the CameraShake it extends.
 */
using UnityEngine;
using ShakeTool;

public class BaseShake : CameraShake {
	//组合了CameraShake所有属性的新组件,方便提取出来
}
