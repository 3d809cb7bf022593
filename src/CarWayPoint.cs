/*
 * A route node linked to following nodes through list_otm. In edit mode it draws each link as a
 * gizmo, a context-menu action clones and links a new node, and GetNext picks the next node.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * 路径节点，可在Inspector中指定目标节点关系，并支持连续寻路
 */
[ExecuteInEditMode]
public class CarWayPoint : MonoBehaviour
{
	public List<CarWayPoint> list_otm;


	public CarWayPoint ()
	{
		list_otm = new List<CarWayPoint> ();
	}

	[ContextMenu("Clone")]
	void CloneWaypoint()
	{
		CarWayPoint cwp = GameObject.Instantiate(this, transform.position, transform.rotation);
		// The copy inherits this node's links, so they are cleared before the copy is added as a
		// link from this node.
		cwp.list_otm.Clear ();
		list_otm.Add(cwp);
		cwp.transform.SetParent(transform.parent);
		cwp.gameObject.name = "Waypoint";
	}
	/**
	 * 该函数内容非建议修改，不了解的情况编辑后果自负
	 * 【注意】引用Gizmos.DrawLine的渲染内容，只能在Scene面板预览，Game面板无法显示
	 */
	void OnDrawGizmos ()
	{
		if (Application.isPlaying)return;
		Gizmos.color = new Color(1,1,1,.5f);
		Gizmos.DrawCube(transform.position,Vector3.one*5);
		if (list_otm.Count > 0) {
			for (int i = 0; i < list_otm.Count; i++) {
				if (null == list_otm [i]) {
					// A null link ends drawing for this node, so later links go undrawn.
					return;
				}
				Gizmos.color = Color.green;
				Vector3 fromPosition = transform.position + Vector3.up;
				Vector3 targetPosition = list_otm [i].transform.position+ Vector3.up;
				Gizmos.DrawLine (fromPosition, targetPosition);

				Gizmos.color = Color.blue;
				Vector3 p = targetPosition - fromPosition;
				float magnitude = p.magnitude;
				Vector3 normal = p / magnitude;//单位向量(规范化向量)
				// A small cube 3 units short of the target marks the link's direction.
				Gizmos.DrawCube(targetPosition-normal*3,Vector3.one);
			}
		}
	}

	/**
	 * 获取连接的下一个路点，无连接则返回自身
	 */
	public CarWayPoint GetNext(){
		if(null == list_otm){
			return this;
		}
		if(list_otm.Count <= 0){
			return this;
		}
		// The integer maximum is exclusive: with 3 links the index is 0, 1 or 2.
		return list_otm[Random.Range(0,list_otm.Count)];
	}
}
