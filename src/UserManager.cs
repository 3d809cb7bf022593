using UnityEngine;
using UnityEngine.UI;
using com.playGenesis.VkUnityPlugin;

/// <summary>
/// The VK window's row of the player: name and picture.
/// </summary>
public class UserManager : MonoBehaviour
{
	public Text t;
	public RawImage image;
	public VKUser friend;

	public void setUpImage(Texture2D texture)
	{
		image.texture = texture;
	}
}
