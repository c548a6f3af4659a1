// The host program: starts the game as the engine would and reads commands from standard input.
public static class Program
{
	public static void Main()
	{
		Host.f_Start();
		Host.f_Run(System.Console.In);
	}
}
