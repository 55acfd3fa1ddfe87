/// <summary>
/// One step of a Command: the operation a soldier is carrying out on the way along the command's
/// path. Command builds it through MakeCurrentOp and keeps it until the step is done; the kinds of
/// step are those of OperationType.
/// </summary>
public class Operation
{
}
