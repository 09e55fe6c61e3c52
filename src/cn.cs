/*
 * A pair of values: Extensions2.GetMethods pairs each method with its parameters as m and Params.
 */
public class cn<T1, T2>
{
	public T1 m;
	public T2 Params;

	public cn(T1 m, T2 Params)
	{
		this.m = m;
		this.Params = Params;
	}
}
