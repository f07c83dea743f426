/*
 * Lets the player paint with the pointer on several full-screen transparent textures, one per tab,
 * and keeps them as PNG files. Awake sizes the dirty flags, creates blank textures, replaces them
 * with saved files, wires the color buttons and selects color 0 and tab 0. Pressing and dragging
 * paint the current tab in the selected color, or erase with a wider clear brush, and mark the tab
 * dirty. OnDisable writes only dirty tabs to disk.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GraphicLine : BaseObject, IDragHandler, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler {
	public List<RawImage> rawImages = new List<RawImage>();
	public List<Vector3> posis;
	public List<Color> colors;
	public List<Button> colorsButton;
	public List<Sprite> colorsSprite;
	public Image cursorPencil;
	public Transform colorSelect;
	public Button colorItem;
	public int selectColorIndex;
	public Transform drawing;
	public int index;
	/// <summary>
	/// Reads and writes the texture of the tab chosen by index, and the cast expects that RawImage
	/// to hold a Texture2D.
	/// </summary>
	public Texture2D Texture2 { get => (Texture2D)GetCurrentImage().texture; set => GetCurrentImage().texture = value; }
	public bool OpenDrag = true;

	private Vector2 lastPosi;
	private bool[] dirtyStates;
	public List<ImageEffect> imageEffects;
	public void CilckSelectItem(int i) {
		ChangeTab(i);
	}
	private void ChangeTab(int i) {
		var currentImage = GetCurrentImage();
		if (currentImage != null) {
			currentImage.gameObject.SetActive(false);
		}
		// Resets the old tab's icon to sprite 0 and gives the new tab sprite 1, so imageEffects
		// must line up with rawImages.
		imageEffects[index].SetImageIndex(0);
		this.index = i;
		GetCurrentImage().gameObject.SetActive(true);
		imageEffects[index].SetImageIndex(1);
	}
	private void Awake() {
		// Must be sized before anything marks a tab dirty, since SetDirty indexes straight into
		// this array.
		dirtyStates = new bool[rawImages.Count];
		AwakeColor();
		ResetCursorPencilPoint();


		for (int i = 0; i < colors.Count; i++) {
			var button = colorsButton[i];
			int tempI = i;
			button.onClick.AddListener(() => {
				SetColorIndex(tempI);
			});
		}

		SetColorIndex(0);
		ChangeTab(0);
	}

	private void AwakeColor() {
		var notColor = GetNotColor();
		foreach (var rawImage in rawImages) {
			Texture2D textTure2D = new Texture2D(Screen.width, Screen.height);
			textTure2D.SetPixels(notColor);
			textTure2D.Apply();
			rawImage.texture = textTure2D;
		}
		LoadImage();
	}

	protected override void OnDisable() {
		base.OnDisable();
		SaveImage();
	}

	private void LoadImage() {
		Debug.Log("LoadImage!");
		for (int i = 0; i < rawImages.Count; i++) {
			string path = GetSavePath(i);
			if (FileControll.FileExist(path)) {
				var texture = GameUtils.IO.BytesToTexture2D(FileControll.ReadFile(path), Screen.width, Screen.height);
				// Saved images are resized to the current screen size, so strokes still line up
				// after a resolution change.
				ReScaleTexture(texture);
				Destroy(rawImages[i].texture);
				rawImages[i].texture = texture;
			}
		}
	}

	private void ReScaleTexture(Texture2D texture) {
		TextureScale.Point(texture, Screen.width, Screen.height);
	}

	private void SaveImage() {
		for (int i = 0; i < rawImages.Count; i++) {
			if (IsDirty(i)) {
				SaveTexture(i, (Texture2D)rawImages[i].texture);
				SetDirty(i, false);
			}
		}
	}

	private void SaveTexture(int index, Texture2D texture) {
		string path = GetSavePath(index);
		if (texture == null) {
			return;
		}
		byte[] bytes = texture.EncodeToPNG();

		// Any exception from the write is swallowed, and SaveImage then clears the tab's dirty
		// flag either way.
		try {
			FileControll.WriteFile(path, bytes);
		}
		catch (Exception) {
		}

	}

	private string GetSavePath(int index) {
		return PhotographWindow.RootURL + $"Image_{index}.png";
	}

	private static Color[] GetNotColor() {
		List<Color> c = new List<Color>();
		// Produces height times width clear pixels in row order to match the texture, which is
		// 2,073,600 entries at 1920x1080.
		for (int i = 0; i < Screen.height; i++) {
			for (int j = 0; j < Screen.width; j++) {
				c.Add(Color.clear);
			}
		}
		return c.ToArray();
	}

	public void SetOpenDrag(bool v) {
		OpenDrag = v;
	}

	public void OnDrag(PointerEventData eventData) {
		if (OpenDrag) {
			Draw(eventData);

		} else {
			Erase(eventData);
		}
	}

	private void Erase(PointerEventData eventData) {
		Draw(eventData, Color.clear, 5);
	}

	private void Draw(PointerEventData eventData) {
		Draw(eventData, colors[selectColorIndex]);
	}

	private void Draw(PointerEventData eventData, Color color, float size = 1) {
		// A moved pointer draws a segment from the last position, and an unmoved one stamps a dot.
		// The sizes passed scale with screen width: at 1920 pixels and size 1 they are 6.4 for a
		// segment and 4.8 for a dot, and erasing passes size 5.
		if (!lastPosi.Equals(eventData.position)) {
			Drawing.PaintLine(lastPosi, eventData.position, Screen.width * size / 300, color, Screen.width * size, Texture2);
		} else {
			Drawing.Paint(lastPosi, Screen.width * size / 400, color, Screen.width * size, Texture2);
		}
		lastPosi = eventData.position;
		Texture2.Apply();
	}

	private void SetCursorPencilPoint(Vector2 point) {
		cursorPencil.rectTransform.position = point;
	}

	public void OnPointerDown(PointerEventData eventData) {
		// Resets the stroke origin so a new press does not join the previous stroke. In erase mode
		// nothing is drawn until dragging starts.
		lastPosi = eventData.position;
		if (OpenDrag) {
			OnDrag(eventData);
		}
		SetDirty(index, true);
	}
	public void DeleteAll() {
		AlertWindow.Show(ConfigManager.GetDialogText(DialogId.DeleteGraphicLine), () => {
			// The cleared page is marked dirty, so its saved file is rewritten cleared.
			Destroy(GetCurrentImage().texture);
			GetCurrentImage().texture = GetNotTexture();
			SetDirty(index, true);
		});
	}

	private RawImage GetCurrentImage() {
		return rawImages[index];
	}

	private Texture GetNotTexture() {
		Texture2D textTure2D = new Texture2D(Screen.width, Screen.height);
		textTure2D.SetPixels(GetNotColor());
		textTure2D.Apply();
		return textTure2D;
	}
	private void SetDirty(int index , bool dirty) {
		dirtyStates[index] = dirty;
	}
	private bool IsDirty(int index ) {
		return dirtyStates[index];
	}

	public void SetColorIndex(int index) {
		cursorPencil.sprite = colorsSprite[index];
		selectColorIndex = index;
	}

	public void OnPointerUp(PointerEventData eventData) {
		lastPosi = eventData.position;
	}
	
	private void ResetCursorPencilPoint() {
		SetCursorPencilPoint((Vector2)colorSelect.transform.position + Screen.height * 0.1f * Vector2.up);
	}

	public void OnBeginDrag(PointerEventData eventData) {
		lastPosi = eventData.position;
	}
}
