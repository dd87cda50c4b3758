/*
 * Keyboard sprite set used for keyboard and mouse devices. It maps each letter key, Tab, Space,
 * Escape and the Shift and Control keys to sprite paths. Any other key, such as digits or arrows,
 * falls back to the inherited Default sprite.
 */
using InControl;

public class KeyboardMouseResourceSet : KeyResourceSet
{
    private const string PREFIX = "Keyboard & Mouse";
	
	public KeyboardMouseResourceSet()
	{
        // Letters map one to one: Key.A to keyA, through Key.Z to keyZ.
        base.Add(Key.A, new SpriteResource("Keyboard & Mouse/keyA"));
        base.Add(Key.B, new SpriteResource("Keyboard & Mouse/keyB"));
        base.Add(Key.C, new SpriteResource("Keyboard & Mouse/keyC"));
        base.Add(Key.D, new SpriteResource("Keyboard & Mouse/keyD"));
        base.Add(Key.E, new SpriteResource("Keyboard & Mouse/keyE"));
        base.Add(Key.F, new SpriteResource("Keyboard & Mouse/keyF"));
        base.Add(Key.G, new SpriteResource("Keyboard & Mouse/keyG"));
        base.Add(Key.H, new SpriteResource("Keyboard & Mouse/keyH"));
        base.Add(Key.I, new SpriteResource("Keyboard & Mouse/keyI"));
        base.Add(Key.J, new SpriteResource("Keyboard & Mouse/keyJ"));
        base.Add(Key.K, new SpriteResource("Keyboard & Mouse/keyK"));
        base.Add(Key.L, new SpriteResource("Keyboard & Mouse/keyL"));
        base.Add(Key.M, new SpriteResource("Keyboard & Mouse/keyM"));
        base.Add(Key.N, new SpriteResource("Keyboard & Mouse/keyN"));
        base.Add(Key.O, new SpriteResource("Keyboard & Mouse/keyO"));
        base.Add(Key.P, new SpriteResource("Keyboard & Mouse/keyP"));
        base.Add(Key.Q, new SpriteResource("Keyboard & Mouse/keyQ"));
        base.Add(Key.R, new SpriteResource("Keyboard & Mouse/keyR"));
        base.Add(Key.S, new SpriteResource("Keyboard & Mouse/keyS"));
        base.Add(Key.T, new SpriteResource("Keyboard & Mouse/keyT"));
        base.Add(Key.U, new SpriteResource("Keyboard & Mouse/keyU"));
        base.Add(Key.V, new SpriteResource("Keyboard & Mouse/keyV"));
        base.Add(Key.W, new SpriteResource("Keyboard & Mouse/keyW"));
        base.Add(Key.X, new SpriteResource("Keyboard & Mouse/keyX"));
        base.Add(Key.Y, new SpriteResource("Keyboard & Mouse/keyY"));
        base.Add(Key.Z, new SpriteResource("Keyboard & Mouse/keyZ"));
		
		// Each key appears once here; adding a key twice would throw in the base Add.
		base.Add(Key.Tab, new SpriteResource("Keyboard & Mouse/keyTab"));
		base.Add(Key.Space, new SpriteResource("Keyboard & Mouse/keySpace"));
		base.Add(Key.Escape, new SpriteResource("Keyboard & Mouse/keyEsc"));
		
		// The generic, left and right Shift keys all show the same sprite. Each entry is a
		// separate SpriteResource, so the sprite is cached per entry rather than shared.
		base.Add(Key.Shift, new SpriteResource("Keyboard & Mouse/keyShift"));
		base.Add(Key.LeftShift, new SpriteResource("Keyboard & Mouse/keyShift"));
		base.Add(Key.RightShift, new SpriteResource("Keyboard & Mouse/keyShift"));
		
		// The three Control keys share the keyCtrl sprite in the same way.
		base.Add(Key.Control, new SpriteResource("Keyboard & Mouse/keyCtrl"));
		base.Add(Key.LeftControl, new SpriteResource("Keyboard & Mouse/keyCtrl"));
		base.Add(Key.RightControl, new SpriteResource("Keyboard & Mouse/keyCtrl"));
	}
}
