// The start: builds the scene, then runs one typed command a line until the input ends.
var scene = new Scene();
string command;
while ((command = System.Console.ReadLine()) != null)
{
	scene.Run(command);
}
