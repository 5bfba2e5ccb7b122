/*
 * Serializable data for the player's selection and bonus attributes. The JsonProperty short names
 * are the keys that appear in the saved JSON, so changing one makes earlier saves load that field
 * as its default.
 */
using Newtonsoft.Json;
using UnityEngine;

[System.Serializable]
public class PlayerProperties{
	[JsonProperty(PropertyName = "C")]
	public int selectedCharacterID;//Serve pra diferenciar os personagens que estao na library
	[JsonProperty(PropertyName = "A")]
	public int selectedAlternative;
	[JsonProperty(PropertyName = "T")]
	public int selectedCharacterTransformations;
	[JsonProperty(PropertyName = "Cr")]
	public int selectedColorID;

	[JsonProperty(PropertyName = "AT")]
	public AttributesAdicional attributesAdicional;

	
	/// <summary>
	/// Capping is delegated to the bonus attributes, so attributesAdicional must not be null here.
	/// </summary>
	public void UpdateProperties(){
		attributesAdicional.UpdateProperties();
	}
}

[System.Serializable]
public class AttributesTotal{
	/// <summary>
	/// Range only limits editing in the inspector. Values set from code are not clamped by it.
	/// </summary>
	[Range(0, 2)]
	public float totalDamage;
	[Range(0, 2)]
	public float totalDefense;
	[Range(0, 2)]
	public float totalKi;
	[Range(0, 2)]
	public float totalKiBlastDamage;
}

[System.Serializable]
public class AttributesAdicional{
	[Range(0, 2)]
	[JsonProperty(PropertyName = "DA")]
	public float adicionalDamage;
	[Range(0, 2)]
	[JsonProperty(PropertyName = "DE")]
	public float adicionalDefense;
	[Range(0, 2)]
	[JsonProperty(PropertyName = "KI")]
	public float adicionalKi;
	[Range(0, 2)]
	[JsonProperty(PropertyName = "KIB")]
	public float adicionalKiBlast;

	public AttributesAdicional(float _adicionalDamage, float _adicionalDefense, float _adicionalKi, float _adicionalKiBlast){
		adicionalDamage = _adicionalDamage;
		adicionalDefense = _adicionalDefense;
		adicionalKi = _adicionalKi;
		adicionalKiBlast = _adicionalKiBlast;
	}
	/// <summary>
	/// Json.NET uses this public parameterless constructor when deserializing, then fills the
	/// fields by their short names.
	/// </summary>
	public AttributesAdicional(){

	}
	
	/// <summary>
	/// Only the upper bound is enforced, so 2.5 becomes 2 while negative values are left unchanged.
	/// </summary>
	public void UpdateProperties(){
		if(adicionalDamage > 2){
			adicionalDamage = 2;
		}
		if(adicionalDefense > 2){
			adicionalDefense = 2;
		}
		if(adicionalKi > 2){
			adicionalKi = 2;
		}
		if(adicionalKiBlast > 2){
			adicionalKiBlast = 2;
		}
	}
}
