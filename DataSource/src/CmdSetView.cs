/*
 * Drives one UI view layer: shows a view, pushes it on the layer's stack, or pops the stack,
 * chosen by op.
 */
using UnityEngine;

public class CmdSetView : CmdBase {

	public UIViewLayerId layerId;
	public UIViewId viewId;
	public Operate op;

    public enum Operate
    {
        /// <summary>
        /// Persent shows viewId directly without touching the stack.
        /// </summary>
        Persent,
        StackOpen,
        StackPop,
    }

	protected override void OnDo() {
		switch(op)
		{
		case Operate.Persent:
			UIViewCtrl.GetLayer(layerId).Show(viewId);
			break;
        case Operate.StackOpen:
            UIViewCtrl.GetLayer(layerId).stack.Push(viewId, true);
			break;
        case Operate.StackPop:
            UIViewCtrl.GetLayer(layerId).stack.Pop(true);
            break;
		}
	}
}
