/*
 * Copies inspector values into StaticVariables on Start. It derives upLine and downLine as
 * waterLevel plus and minus quietArea; for example, 0 and 0.5 give 0.5 and -0.5.
 */
using UnityEngine;

public class EditorStaticVariables : MonoBehaviour {

	[SerializeField]
	private float quietArea, ro, waterLevel, sizeMapX, sizeGenerateObjectX, 
	coffWindage = 0.1f;

	void Start () 
	{
		StaticVariables.quietArea = quietArea;
		StaticVariables.ro = ro;
		StaticVariables.waterLevel = waterLevel;
		StaticVariables.upLine = waterLevel + quietArea;
		StaticVariables.downLine = waterLevel - quietArea;
		StaticVariables.sizeMapX = sizeMapX;
		StaticVariables.sizeGenerateObjectX = sizeGenerateObjectX;
	}
	


}
