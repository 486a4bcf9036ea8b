/*
 * Serializable pair of fruit kind and target status, both Undefined until set.
 */
using System;
using UnityEngine;

[Serializable]
public class AcquisitionData  {

	public CObj.FruitTType FruitObjType = CObj.FruitTType.Undefined;	
	public CObj.FruitTargetType FruitTarget = CObj.FruitTargetType.Undefined;

    public AcquisitionData()  {

	}
	
}
