/*
 * Debug overlay listing every WorldPiece found at Start, sorted by name with embedded numbers
 * compared numerically. It draws one coloured label per piece showing the piece's load and
 * activation states. Each label's column and row come from the digits at the end of the piece
 * name. Its colour comes from the activation state once the piece is loaded, and from the load
 * state otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public class WorldLoadViewer : MonoBehaviour {

    private List<WorldPiece> pieces;

    private Color loadedColor = Color.green;
    private Color loadingColor = Color.yellow;
    private Color unloadedColor = Color.red;

    public static bool show = false;

    private void Start() {
        // PadNumbers pads each digit run to ten digits, so Piece2 sorts before Piece10.
        pieces = FindObjectsOfType<WorldPiece>()
            .OrderBy(piece => PadNumbers(piece.name))
            .ToList();
    }

    private void DebugPieces() {
        for (int i = 0; i < pieces.Count; i++) {
            WorldPiece piece = pieces[i];
            string index = GetSECTRIndex(piece.name);
            int x = 0;
            int pieceZ = 0;
            // One digit is the row only, two digits are column then row, and three are a two-digit
            // column then row. Empty or longer suffixes leave both at 0. Example: suffix 124 gives
            // column 12 and row 4, so the label sits at x 2400 and y Screen.height - 180 + 56.
            if (index.Length == 1) {
                pieceZ = int.Parse(index.Substring(0, 1));
            } else if (index.Length == 2) {
                x = int.Parse(index.Substring(0, 1));
                pieceZ = int.Parse(index.Substring(1, 1));
            } else if (index.Length == 3) {
                x = int.Parse(index.Substring(0, 2));
                pieceZ = int.Parse(index.Substring(2, 1));
            }
            string piecePath = string.Format("{0} [{1}][{2}]", index, piece.LoadingState, piece.ActivatingState);
            DebugInfo.PrintLabel(new Rect(x * 200, Screen.height - 180 + pieceZ * 14, 200f, 20f),
                new GUIContent(piecePath), GetColorForWorldPiece(piece));
        }
    }

    /// <summary>
    /// Walks backward collecting digits until the first non-digit, and the stack turns them back
    /// into reading order. Example: Sector_37 yields 37, while a name ending in a letter yields an
    /// empty string.
    /// </summary>
    private string GetSECTRIndex(string sectrPath) {
        Stack<char> sectrIndex = new Stack<char>();

        for (int i = sectrPath.Length - 1; i >= 0; i--) {
            if (!char.IsNumber(sectrPath[i])) break;
            sectrIndex.Push(sectrPath[i]);
        }

        StringBuilder builder = new StringBuilder();
        builder.Append(sectrIndex.ToArray());

        return builder.ToString();
    }

    private Color GetColorForState(float loadProgress) {
        if (loadProgress == 0f) {
            return unloadedColor;
        } else if (loadProgress > 0f && loadProgress < 1f) {
            return loadingColor;
        } else {
            return loadedColor;
        }
    }

    /// <summary>
    /// Loading and unloading both show orange, and values outside the listed cases fall back to
    /// white.
    /// </summary>
    private Color GetColorForWorldPiece(WorldPiece piece) {
        if (piece.LoadingState == WorldPiece.LoadState.Loaded) {
            return GetColorForActivationState(piece.ActivatingState);
        }
        return GetColorForLoadState(piece.LoadingState);
    }

    private Color GetColorForLoadState(WorldPiece.LoadState loadState) {
        switch (loadState) {
            case WorldPiece.LoadState.Loading:
                return Colors.Orange;
            case WorldPiece.LoadState.Loaded:
                return Colors.Beige;
            case WorldPiece.LoadState.Unloading:
                return Colors.Orange;
            case WorldPiece.LoadState.Unloaded:
                return Colors.SlateGray;
            default:
                return Color.white;
        }
    }

    private Color GetColorForActivationState(WorldPiece.ActivationState state) {
        switch (state) {
            case WorldPiece.ActivationState.Activating:
                return Colors.Orange;
            case WorldPiece.ActivationState.Activated:
                return Colors.SpringGreen;
            case WorldPiece.ActivationState.Inactivating:
                return Colors.Orange;
            case WorldPiece.ActivationState.Inactivated:
                return Colors.BabyBlue;
            default:
                return Color.white;
        }
    }

    /// <summary>
    /// Runs of ten or more digits are left unchanged, so A7 becomes A0000000007.
    /// </summary>
    private string PadNumbers(string input) {
        return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
    }
}
