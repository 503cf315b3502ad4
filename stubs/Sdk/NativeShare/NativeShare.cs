// Stands in for the NativeShare plugin (the device's share sheet), which can't be had here: Share
// writes the text and the files it was given to the log.
using System.Collections.Generic;
using UnityEngine;

public class NativeShare
{
    private readonly List<string> files = new List<string>();
    private string text = string.Empty;

    public NativeShare AddFile(string filePath)
    {
        this.files.Add(filePath);
        return this;
    }

    public NativeShare SetText(string value)
    {
        this.text = value;
        return this;
    }

    public void Share()
    {
        Debug.Log("NativeShare: Share(text: " + this.text + ", files: " + string.Join(", ", this.files) + ")");
    }
}
