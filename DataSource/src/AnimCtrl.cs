/*
 * Drives an Animator from inspector fields. Each frame a pending Action fires once as a trigger
 * named after its enum value, and moveSpeed feeds the MoveSpeed parameter and picks which upper
 * layer is weighted in.
 */
using UnityEngine;
public class AnimCtrl : MonoBehaviour
{
	public enum Layer
	{
		MotionLayer,
		ActionLayer,
		MotionOverrideLayer,
	}
	public enum Action
	{
		None,
		Jump,
		Misc1,
		Misc2,
		Misc3,
		Land,
		Run,
		Stand
	}
	public float moveSpeed;
	public Animator anim;
	public Action action = Action.None;
	private void Update()
	{
		if( action != Action.None )
		{
			anim.SetTrigger( action.ToString() );
			action = Action.None;
		}
		anim.SetFloat( "MoveSpeed", moveSpeed );
		bool isMove = ( 0 < moveSpeed );
		// The enum order doubles as the layer index (ActionLayer 1, MotionOverrideLayer 2). A
		// speed of 0 or less weights the action layer in, and any positive speed weights the
		// override layer in.
		anim.SetLayerWeight( ( int )( Layer.ActionLayer ), isMove ? 0.0f : 1.0f );
		anim.SetLayerWeight( ( int )( Layer.MotionOverrideLayer ), isMove ? 1.0f : 0.0f );
	}
}
