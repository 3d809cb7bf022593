/*
 * ShowStatic creates the window from Resources once, brings its canvas to the front through
 * UIManager, rebuilds the rows and pauses the game. Close runs from the button, or from Escape
 * while this canvas is on top; it removes the canvas from UIManager and destroys the window. A
 * destroyed Unity object compares equal to null, so the next ShowStatic builds a fresh one.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The collection window (prefab "CollectionUI"): one row per card of Collection.Instance, with
/// its picture (the closed picture until it is collected or bought), name, fragments and state.
/// </summary>
public class CollectionUI : MonoBehaviour
{
	private const string PREFAB_NAME = "CollectionUI";

	public RectTransform itemsContainer;
	public Image itemPrefab;
	public Button closeButton;

	private static CollectionUI instance;
	private Canvas canvas;

	public static void ShowStatic()
	{
		if (instance == null)
		{
			instance = Instantiate(Resources.Load<CollectionUI>(PREFAB_NAME));
			instance.canvas = instance.GetComponent<Canvas>();
			instance.closeButton.onClick.AddListener(instance.Close);
		}
		UIManager.SetToFront(instance.canvas);
		instance.UpdateItems();
		AppInfo.Instance.Pause = true;
	}

	void UpdateItems()
	{
		foreach (var old in itemsContainer.GetComponentsInChildren<Image>(true))
		{
			// Only direct children are rows; their own child Images are skipped, since destroying
			// the row takes them too.
			if (old.transform.parent == itemsContainer)
				Destroy(old.gameObject);
		}

		foreach (var item in Collection.Instance.items)
		{
			CollectionItemState state = item.CurrentItemState;
			Image row = Instantiate(itemPrefab);
			row.transform.SetParent(itemsContainer);
			// SetParent keeps world scale by default, so the local scale is reset to one.
			row.transform.localScale = Vector3.one;
			// Success and Open show the real icon; Close and Progress show
			// Collection.Instance.CloseSpite.
			row.sprite = state == CollectionItemState.Success || state == CollectionItemState.Open ? item.icon : Collection.Instance.CloseSpite;
			row.GetComponentInChildren<Text>().text = XLocalization.Get(item.name) + " " + item.CurrentProgress + "/" + item.maxProgress + " " + XLocalization.Get(state.ToString());
		}
	}

	void Update()
	{
		if (UIManager.isTopWindow(canvas) && Input.GetKeyDown(KeyCode.Escape))
			Close();
	}

	public void Close()
	{
		UIManager.Remove(canvas);
		Destroy(gameObject);
	}
}
