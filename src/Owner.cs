/// <summary>
/// Which hero has an item or spell equipped (None: neither).
/// </summary>
public enum Owner {
    None,
    Cat,
    Dog,
}
