/// <summary>
/// A list of item slots that rebuilds its slots from the data.
/// </summary>
public interface ItemListInterface {
    void reload();
}
