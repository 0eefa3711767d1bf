/*
 * Generic contract with list and single-item forms of GET and POST, each typed by T; several
 * service interfaces extend it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DranoLia.Services
{
    public interface IBaseService<T>
    {
        Task<IEnumerable<T>> GetTaskAsync();
        Task<T> GetTaskObjAsync();
        Task<IEnumerable<T>> PostTaskAsync(object obj);
        Task<T> PostTaskObjAsync(object obj);
    }
}
