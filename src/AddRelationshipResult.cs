/// <summary>
/// Outcome of an attempt to add an entry to a relationship list.
/// </summary>
public enum AddRelationshipResult
{
    Success,             //添加成功
    ExceedMaxCount,      //超过上限
    AlreadyExist,        //已在列表中
}
