/// <summary>
/// Product pricing models.
/// </summary>
public enum ProductType
{
    Freemium,
    Paymium
}
