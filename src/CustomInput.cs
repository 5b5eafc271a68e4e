/*
 * Copies Unity's touches each frame into a static CustomTouch array whose positions are rescaled
 * so the screen centre is (0,0) and the edges are -1 and 1; other code reads them through the
 * static touches, touchCount and GetTouch members.
 */
using UnityEngine;
[AddComponentMenu("Shared/Custom Input")]
public class CustomInput : MonoBehaviour
{
	#region Data

	protected static CustomTouch[] m_Touches = null;

	#endregion
	
	#region Methods

	protected CustomTouch ConvertTouch(Touch src)
	{
		var dest = new CustomTouch();
		dest.fingerId = src.fingerId;
		dest.deltaTime = src.deltaTime;
		dest.tapCount = src.tapCount;
		dest.phase = src.phase;
		dest.position = ConvertPosition(src.position);

		// The prior point is converted separately so deltaPosition is in the same scaled units as
		// position.
		var priorPosition = ConvertPosition(src.position - src.deltaPosition);
		dest.deltaPosition = dest.position - priorPosition;
		
		return dest;
	}
	
	/// <summary>
	/// Divides by screen size, then subtracts 0.5 and doubles: on an 800x600 screen, (600,150)
	/// becomes (0.75,0.25), then (0.5,-0.5).
	/// </summary>
	protected static Vector2 ConvertPosition(Vector2 position)
	{
		var dest = position;

		dest.x /= Screen.width;
		dest.y /= Screen.height;
		
		dest.x -= 0.5f;
		dest.y -= 0.5f;
		dest.x *= 2;
		dest.y *= 2;
		
		return dest;
	}
	
	#endregion
	
	#region Properties
	
	public static CustomTouch[] touches
	{
		get
		{
			return m_Touches;
		}
	}

	public static int touchCount
	{
		get
		{
			return m_Touches != null
				? m_Touches.Length
					: 0;
		}
	}

	/// <summary>
	/// With no touches the array is null, so check touchCount first.
	/// </summary>
	public static CustomTouch GetTouch ( int index )
	{
		return m_Touches[index];
	}
	#endregion

	#region MonoBehaviour interface
	void Start()
	{
	}
	
	void Update ()
	{
		var inputCount = Input.touchCount;
		
		if (inputCount > 0)
		{
			// The array is reused while the count is unchanged; every slot is overwritten below.
			if (m_Touches == null || m_Touches.Length != inputCount)
			{
				m_Touches = new CustomTouch[inputCount];
			}
			
			for (var i = 0; i < inputCount; ++i)
			{
				var src = Input.GetTouch(i);
				m_Touches[i] = ConvertTouch(src);
			}
		}
		else
		{
			// No touches leaves null rather than an empty array.
			m_Touches = null;
		}
	}
	#endregion
}

#region CustomTouch
public struct CustomTouch
{
	#region Methods
	
	public CustomTouch(Vector2 pos)
	{
		fingerId = 0;
		position = pos;
		deltaPosition = Vector2.zero;
		deltaTime = 0;
		tapCount = 0;
		phase = TouchPhase.Began;
	}
	#endregion
	
	#region System.Object interface
	
	public override string ToString()
	{
		return string.Format (
			"[CustomTouch] fingerId={0}, position={1}, deltaPosition={2}, deltaTime={3}, tapCount={4}, phase={5}",
			fingerId,
			position.ToString("F4"),
			deltaPosition.ToString("F4"),
			deltaTime.ToString ("F2"),
			tapCount,
			phase
			);
	}
	
	#endregion
	
	#region Data
	
	public int fingerId;
	public Vector2 position;
	public Vector2 deltaPosition;
	public float deltaTime;
	public int tapCount;
	public TouchPhase phase;
	
	#endregion
}
#endregion
