/*
 * Local provider that reads a whole file as text through FileManagement.Open and returns it
 * unparsed. A file that is missing or cannot be opened makes the call throw.
 */
namespace Eltetec.Common.DataAccess.Providers
{
    using System;
    using System.IO;
    using System.Threading.Tasks;
	using Eltetec.Common.Helpers;
    using Eltetec.Common.Helpers.File;

    public  class XMLFileProvider : LocalDataProvider
    {
		public XMLFileProvider()
        {
            
        }
         public async Task<string> ReadFile(string filePath)
        {			
			string result = "";

			using (StreamReader reader = new StreamReader(FileManagement.Open(filePath, FileMode.Open)))
            {
				result = await reader.ReadToEndAsync();
            }

			return result;
        }
    }
}
