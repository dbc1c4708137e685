/*
 * Wraps a label's text into lines that fit the label's width and replaces that label with one new
 * GuiLabel per line. On wake, CountAmount splits the text into space-ending words and packs them
 * into lines, filling texts and counter. Create then reads both to build the stacked labels, so it
 * must run after CountAmount.
 */
using UnityEngine;

using System.Collections.Generic;
public class FontAcomodator : MonoBehaviour 
{

    public GuiLabel label;

    int counter = 0;
    public List<GuiLabel> labels = new List<GuiLabel>();
    public List<string> texts = new List<string>();

	// Use this for initialization
	void Awake () 
    {
        CountAmount();
        Create();

        Debug.Break();
	}

    private void CountAmount() 
    {
        int index = 0;
        float width = 0.0f;

        bool ended = false;

        string word;
        string currentText = "";
        while (!ended)
        {
            // GetWord leaves index on the space that ends the word, and the increment below steps
            // past it.
            word = GetWord(ref index);
            Vector2 size = label.GUIStyle.CalcSize(new GUIContent(word));
            // Each word's measured width is added along with 2 units of padding.
            width += size.x + 2;
            // An overflowing word starts the next line, with its own width as the new running
            // total. For example, with a width of 100, words measuring 60 and 50 give 62 and then
            // 114, so the first word becomes a line and the count restarts at 52.
            if (width >= label.width)
            {
                texts.Add(currentText);
                width = size.x + 2;
                currentText = word == null ? "" : word;
                counter++;
            }
            else
                currentText += word;
            index++;
            // Once the text is used up, whatever is still in the current line is stored as the
            // last line.
            if (index >= label.text.Length)
            {
                texts.Add(currentText);
                counter++;
                ended = true;
            }
        }
    }

    string GetWord(ref int index) 
    {
        string res = "";
        bool done = false;

        while (!done) 
        {
            // Reads from index onward, so index must fall inside the text.
            char c = label.text[index];
            res += c;
            if (c == ' ') {
                done = true; 
            }
            else
                index++;

            if (index >= label.text.Length)
                done = true;
        }
        return res;
    }

    void Create() 
    {
        for (int i = 0; i < counter; ++i)
        {
            GameObject gam = new GameObject("bioline");
            gam.transform.parent = label.transform.parent;
            gam.transform.localPosition = Vector3.zero;

            GuiLabel l = gam.AddComponent<GuiLabel>();
            l.GUIStyle = new GUIStyle(label.GUIStyle);
            l.x = label.x + 3;
            // Rows are spaced 18 apart, which matches the fixed height of 18.
            l.y = label.y + i * 18;
            l.width = 170;
            l.height = 18;
            l.rotation = label.rotation;
            l.visible = label.visible;
            l.color = label.color;
            l.text = texts[i];
            labels.Add(l);
        }
        label.text = "";
        // The source label is destroyed only after its text and style have been copied to the new
        // rows.
        Destroy(label.gameObject);
    }
	
	void Start () 
    {
	
	}
	
    void Update()
    {

    }
}
