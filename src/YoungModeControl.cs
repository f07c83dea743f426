/*
 * Loads the YoungMode prefab from Resources by name, writes this component's limit time and
 * position onto it, and hands it to EgoTool.Instance with the transform of the GameObject found by
 * the layer name.
 */
using UnityEngine;

public class YoungModeControl : BaseObject 
{
	[Range(0,24)]
	public float time;
	public Vector3 pos;
	public string layer = "TopLayer";
	public string prefab = "YoungMode"; 


	protected override void OnStart ()
	{
		base.OnStart ();
		Init ();
	}
	
	public void Init()
	{
		
		GameObject target = GameObject.Find (layer);
		  
		YoungMode youngObj = Resources.Load<YoungMode>(prefab);

		youngObj.LimitTime  = this.time;

		youngObj.pos  = this.pos; 

		EgoTool.Instance (youngObj.gameObject,target.transform) ;
		
	}
	
}
