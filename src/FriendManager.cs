using UnityEngine;
using UnityEngine.UI;
using com.playGenesis.VkUnityPlugin;

/// <summary>
/// A VK window's row of one friend: name and picture.
/// </summary>
public class FriendManager : MonoBehaviour
{
	public Text t;
	public RawImage image;
	public VKUser friend;

	public void setUpImage(Texture2D texture)
	{
		image.texture = texture;
	}
}
