// Stand-in for NGUI: the panel and label fields the game sets. Nothing is drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

public class UILabel : MonoBehaviour
{
	public float alpha = 1f;
	public string text = "";
}
