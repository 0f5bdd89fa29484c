/*
 * Generic pool contract: Get hands out a PoolItem wrapper; Recycle takes items back.
 */
namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
	internal interface IObjectPool<T>
	{
		PoolItem<T> Get();
		void Recycle(T item);
	}
}
