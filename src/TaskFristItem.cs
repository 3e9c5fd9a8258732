/// <summary>
/// The fixed first slot of the task list (task 100).
/// </summary>
public class TaskFristItem : TaskItem
{
}
