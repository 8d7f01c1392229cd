/*
 * Lays out ten copies of init in a row. Each copy is placed one unit further along this object's z
 * axis and is fainter than the one before. All copies are parented to this object's parent, and
 * this object ends ten units ahead of where it began.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Go : MonoBehaviour
{
	public GameObject init;

	public void Start()
	{
		int i;
		for (i = 0; i < 10; i++)
		{
			object clone = UnityEngine.Object.Instantiate(this.init, this.transform.position, Quaternion.identity);
			{
				// Alpha runs from 0.5 for the first copy down to 0.05 for the tenth, where i is 9.
				float val = 0.5f - 0.05f * i;
				object cloneRenderer = RuntimeServices.GetProperty(clone, "renderer");
				object cloneMaterial = RuntimeServices.GetProperty(cloneRenderer, "material");
				object cloneColor = RuntimeServices.GetProperty(cloneMaterial, "color");
				RuntimeServices.SetProperty(cloneColor, "a", val);
				// Color is a value type, so the changed copy must be written back through material
				// and renderer before it takes effect.
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(cloneMaterial, "color", cloneColor), new UnityRuntimeServices.MemberValueTypeChange(cloneRenderer, "material", cloneMaterial), new UnityRuntimeServices.MemberValueTypeChange(clone, "renderer", cloneRenderer) });
				object tr = RuntimeServices.GetProperty(clone, "transform");
				// Sharing the parent keeps the copies as siblings of this object rather than its
				// children.
				RuntimeServices.SetProperty(tr, "parent", this.transform.parent);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(clone, "transform", tr) });
			}
			this.transform.Translate(0, 0, 1);
		}
	}

	public void Main()
	{
	}
}
