/*
 * Pairs a user's image texture with that user's VK id.
 */
using UnityEngine;

public class VKFriedImage {
	public Texture2D Img;
	public long VKUserId;
	public VKFriedImage()
	{
		
	}
}
