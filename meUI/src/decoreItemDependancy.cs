/*
 * Groups an Image, a GameObject and an Animator into one serializable record.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[Serializable]
public class decoreItemDependancy
{
	public Image _ref_Image;

	public GameObject _ref_ps;

	public Animator _ref_Aniamtor;
}
