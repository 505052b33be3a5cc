/*
 * Stand-in for the EasyFont text renderer plug-in: it keeps the text and colours the scripts set,
 * for a host to show. Nothing is drawn.
 */
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
	public string Text;
	public Color FontColorTop;
	public Color FontColorBottom;
}
