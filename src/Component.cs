/// <summary>
/// One undo step, run through CommandHistory: Apply does it the first time, Undo reverts it, Redo does
/// it again. (The program's own contract, not System.ComponentModel.Component.)
/// </summary>
public interface Component
{
	void Apply();

	void Undo();

	void Redo();

	string GetName();

	string GetDescription();
}
