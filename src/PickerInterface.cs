/// <summary>
/// What a PickerButton tells when it is clicked.
/// </summary>
public interface PickerInterface {
    void select(string id, string imagePath);
}
