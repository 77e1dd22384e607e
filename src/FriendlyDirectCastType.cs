/// <summary>
/// Who a friendly spell is cast on directly.
/// </summary>
public enum FriendlyDirectCastType {
    None,
    Self,
    Other,
    Both,
}
