/// <summary>
/// The kind of member a data binding reads or writes by name.
/// </summary>
public enum ReflectionFieldType
{
    Field,
    Property,
    Method
}
