/*
 * Entry point: creates a Game and hands all control to its Run method.
 */
namespace PELVENOR;

class Program {
	static void Main() {
		new Game().Run();
	}
}
