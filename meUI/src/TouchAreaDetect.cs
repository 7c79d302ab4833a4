using UnityEngine;

public class TouchAreaDetect : MonoBehaviour {
	public GameObject myGameObject;
	PolygonCollider2D pColider;
	static TouchAreaDetect instace;
	// Use this for initialization
	void Start () {
		instace = this;
	}

	/// <summary>
	/// Uses whichever instance ran Start last; before any Start has run the instance is null.
	/// </summary>
	public static void Highlight ( GameObject gobj ) {
		instace.HiglightGrid ( gobj );
	}

	/// <summary>
	/// Outlines gObj's PolygonCollider2D in red for two seconds.
	/// </summary>
	void HiglightGrid ( GameObject gObj ) {
		myGameObject				= gObj;
		pColider					= gObj.GetComponent<PolygonCollider2D> ( );
		highlightAroundCollider		( pColider, Color.red, Color.red, 0.1f );
	}

	/// <summary>
	/// Reuses an existing LineRenderer on the object, but each call creates a new material.
	/// BoxCollider2D gets no outline.
	/// </summary>
	void	highlightAroundCollider(Component cpType, Color beginColor, Color endColor, float hightlightSize = 0.3f ) {     
		// Check if we already have a Line Renderer
		LineRenderer lineRenderer = cpType.gameObject.GetComponent<LineRenderer>();
        
		// Otherwise create one
		if(lineRenderer == null){
			lineRenderer = cpType.gameObject.AddComponent<LineRenderer>();
		}
    
		// Set to Default material
		lineRenderer.sortingOrder	= 1;
        lineRenderer.material		= new Material(Shader.Find("Sprites/Default"));
		lineRenderer.material.color = UnityEngine.Color.red;
		float widthMultiplyer		= 10;
		if(cpType is PolygonCollider2D){
			// Get the colliders actual vertex points (in local values, not world)
			Vector2[] points	= (cpType as PolygonCollider2D).points;  
        
			// Set the Line Renderers colors alpha value to 1
			lineRenderer.SetColors(beginColor, endColor);  
			lineRenderer.SetWidth(hightlightSize, hightlightSize );
			lineRenderer.widthMultiplier = 1;			
			// Convert points from local to world space
			for(int i = 0; i < points.Length; i++){
				// Collider points are local, but the line renderer is given world positions.
				points[i] = cpType.transform.TransformPoint(points[i]);
            
			}
        
			// Initializes the points for the Line Render and + 1 for the last connecting point
			lineRenderer.SetVertexCount(points.Length + 1);
        
			// Loop through the points
			for(int i = 0; i < points.Length; i++){
				// Position the Line Renderer
				Vector3 position = ((Vector3)points[i]);
				// z = -1 puts the outline in front of sprites at z 0.
				position.z = -1;
				lineRenderer.SetPosition(i, position);
            
				// Reconnect with the first point to complete the outline
				if(i == points.Length - 1){
					position = ((Vector3)points[0]);
					position.z = -1;
					// One extra vertex repeats the first point, so the outline closes into a loop.
					lineRenderer.SetPosition(points.Length, position);
				}
			}
			// The timer lives on myGameObject, the same object, and removes the line after 2
			// seconds.
			AutoDestroyComponent autoD = myGameObject.AddComponent<AutoDestroyComponent>();
			autoD.timeToDestroy			= 2;
			autoD.doDestroyComponent ( lineRenderer );
		}
		else if ( cpType is BoxCollider2D ) {
			
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
