/// <summary>
/// One dispatched event: its type and the values it carries.
/// </summary>
public class KBaseEvent<T0, T1>
{
    public T0 type;
    public T1 data;

    public KBaseEvent(T0 type, T1 data)
    {
        this.type = type;
        this.data = data;
    }
}
