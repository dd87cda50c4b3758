/*
 * Shows or hides map pieces according to World unlock state, and reveals a piece once its area is
 * unlocked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MapStack : MonoBehaviour {
	[SerializeField] MapArea[] pieces;

	void Awake() {
		for(int i = 0; i < pieces.Length; i++) {
			MapArea piece = pieces[i];
			
			if(World.IsUnlocked(piece.Area)) {
				piece.Show();
			}
			else {
				piece.Hide();
			}
		}

		
		// Static event, hence the unsubscribe in OnDestroy.
		World.OnUnlocked += OnAreaUnlocked;
	}

void OnDestroy() {
		World.OnUnlocked -= OnAreaUnlocked;
	}

	void OnAreaUnlocked(World.AreaUnlockedArgs args) {
		WelviDex.Logger.Logger.Log("OnAreaUnlocked: " + args.Area.name);
		// Only shows matching pieces; nothing here hides a piece again.
		for(int i = 0; i < pieces.Length; i++) {
			if(pieces[i].Area == args.Area) {
				pieces[i].Show();
			}
		}
	}
}

[Serializable]
public class MapArea {
	[SerializeField] Area area;
	[SerializeField] Image image;

	public Area Area { get { return area; } } 

	public void Hide() {
		// Transparent rather than disabled, so the image stays active.
		image.color = Color.clear;
	}

	public void Show() {
		image.color = Color.white;
	}
}
