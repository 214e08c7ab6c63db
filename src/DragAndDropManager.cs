/*
 * Keeps lists of live Drag and DropArea components, filled from their NewDrag and NewDropArea
 * events, and resolves drops. Each frame, Update prunes destroyed entries and sets dragAbove on
 * the area nearest each drag that overlaps one. On a Drop event, it gathers the areas whose rect
 * overlaps the drag's Area. With none, it calls Invalidate; otherwise the nearest area gets Accept
 * and then DropReceived.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Game Scripts/Drag And Drop Manager")] 
public class DragAndDropManager : MonoBehaviour {
	
	List<DropArea> areas = new List<DropArea>();
	List<Drag> drags = new List<Drag>();
	
	void Awake(){ 
		//percibimos los eventos del juego
		EventRouter.Subscribe("Drop", Drop);
		EventRouter.Subscribe("NewDropArea", NewDropArea);
		EventRouter.Subscribe("NewDrag", NewDrag);
	}
	
	//******************************************************
	private void NewDropArea(EventRouter.Event evt)
	{
		areas.Add((DropArea)evt.Sender);
	}
	
	//******************************************************
	private void NewDrag(EventRouter.Event evt)
	{
		drags.Add((Drag)evt.Sender);
	}
	
	//******************************************************
	void Update () 
	{
		// Unity's == makes destroyed components compare equal to null. The i-- rechecks the index
		// that the removal shifted into.
		for(var i = 0; i < drags.Count; i++)
		{
			if(drags[i] == null)
			{
				drags.RemoveAt(i--);
			}
		}
		
		for (var i = 0; i < areas.Count; i++) 
		{ 
			if (areas[i] == null) 
			{
				areas.RemoveAt(i--);
			}
			else
			{
				// Flags are cleared before marking, so they reflect only this frame's drags.
				areas[i].dragAbove = false;
			}
		}

		foreach(var drag in drags)
		{
			var dropArea = FindCollisioningDropArea(drag);
			if(dropArea)
			{
				dropArea.dragAbove = true;
			}
		}
	}
	
	//******************************************************
	private DropArea FindCollisioningDropArea(Drag drag)
	{
		
		var pos = drag.transform.position;
		var rect = drag.Area;

		var filtered = new List<DropArea>();
		foreach (var area in areas)
		{
			if (RectIntersection(area.area, rect))
			filtered.Add(area);
		}
		
		DropArea result = null;
		float minSqrMagnitude = Mathf.Infinity;
		foreach (var area in filtered)
		{
			// The highlight ranks areas by rect centre, while Drop ranks them by the area's
			// transform position. With equal distances, the earliest area in the list wins.
			var areaCenter = new Vector3(area.area.x + area.area.width * 0.5f, area.area.y + area.area.height * 0.5f);						
			var sqrMagnitude = (areaCenter - pos).sqrMagnitude;		
			if(sqrMagnitude < minSqrMagnitude)
			{
				minSqrMagnitude = sqrMagnitude;
				result = area;
			}
		}
		
		return result;
		
	}
	
	//******************************************************
	private void Drop(EventRouter.Event evt)
	{
		
		var drag = evt.Sender as Drag;
		var pos = drag.transform.position;
		var rect = drag.Area;
				
		var filtered = new List<DropArea>();
		for (var i = 0; i < areas.Count; i++) 
		{ 
			if (areas[i] == null) 
			{
				areas.RemoveAt(i--);
			}
		}
		foreach (var area in areas)
		{
			if (RectIntersection(area.area, rect)) 
			{
				filtered.Add(area);
			}
		}
		
		// No overlapping area means the drag's object receives OnInvalidateDrag.
		if (filtered.Count == 0)
		{
			drag.Invalidate();
			return;
		}
		
		DropArea result = null;
		float minSqrMagnitude = Mathf.Infinity;
		foreach (var area in filtered)
		{						
			var sqrMagnitude = (area.transform.position - pos).sqrMagnitude;		
			if(sqrMagnitude < minSqrMagnitude)
			{
				minSqrMagnitude = sqrMagnitude;
				result = area;
			}
		}
		
		// OnAcceptDrag reaches the dragged object before the area sends OnDrop.
		drag.Accept();
		result.DropReceived(drag);
		
	}
	
	//******************************************************
	public bool RectIntersection(Rect r1, Rect r2)
	{
		//verifica si dos areas de un objeto estan colisionando
		return r1.x + r1.width > r2.x &&
		r1.x < r2.x + r2.width &&
		r1.y + r1.height > r2.y &&
		r1.y < r2.y + r2.height;
	}

}
