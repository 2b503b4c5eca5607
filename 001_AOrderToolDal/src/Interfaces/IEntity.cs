/*
 * Declares a contract that exposes a read-only integer id.
 */
using SQLite;

namespace A_OrderTool.Dal.Interfaces;

public interface IEntity
{
    int id { get; }
}
