/*
 * Generic response wrapper whose success flag, result-present flag, nullable Result and exception
 * message are each set independently of the others.
 */
namespace A_OrderTool.Shared.DtoModels;

public class RalvirixEasyMigrateResponseDto<TEntity> where TEntity : class
{
    public bool IsSucces { get; set; }
    public bool HasResult { get; set; }
    public virtual TEntity? Result { get; set; }
    public string? ExceptionMessage { get; set; }
}
