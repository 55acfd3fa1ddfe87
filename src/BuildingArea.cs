using UnityEngine;

/// <summary>
/// The ground of the base, tagged "BuildArea": blue while the home base is shown, red in a fight
/// or replay. Each colour is a material set on the object; the alpha of the colour is changed by
/// the callers through the renderer.
/// </summary>
public class BuildingArea : MonoBehaviour
{
	public Material BlueMaterial;
	public Material RedMaterial;

	public void ShowBlue()
	{
		SetMaterial(BlueMaterial);
	}

	public void ShowRed()
	{
		SetMaterial(RedMaterial);
	}

	void SetMaterial(Material material)
	{
		if (material != null && renderer != null)
		{
			renderer.material = material;
		}
	}
}
