using System;

/// <summary>
/// A screen resolution kept in the settings.
/// </summary>
[Serializable]
public class SupportedResolution {

    public int width;
    public int height;

    public SupportedResolution() {
    }

    public SupportedResolution(int width, int height) {
        this.width = width;
        this.height = height;
    }

    public override string ToString() {
        return width + "x" + height;
    }
}
