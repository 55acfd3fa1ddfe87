using UnityEngine;

/// <summary>
/// 修改RenderQueue，解决互斥式遮罩的渲染顺序问题，目前用于家园地块的渲染顺序问题。
/// 将此sript挂在渲染元素上，修改renderqueue的值
/// </summary>
public class RenderQueueModifyer : MonoBehaviour {

	public int RenderQueue = 1000; // 目前调整值1000

	// Use this for initialization
	void Start () {
		if (this.renderer == null)
		{
			// 我们当前是目前只依赖了特效上的Mesh组件，所以如果没有，目前不考虑渲染SpriteRenderer等其他类型组件的情况
			return;
		}

		// Reading renderer.material gives this object its own material copy, so objects sharing
		// the material keep their queue.
		this.renderer.material.renderQueue = RenderQueue;
	}
	
}
