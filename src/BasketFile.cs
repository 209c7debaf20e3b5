/*
 * A file of a basket: its Id, its original name and the path of the copy kept by the basket.
 */
namespace Quatevia.Network
{
	public class BasketFile
	{
		public BasketFile(int _id, string _name, string _path)
		{
			Id = _id;
			Name = _name;
			Path = _path;
		}

		public int Id { get; private set; }

		public string Name { get; private set; }

		public string Path { get; private set; }
	}
}
