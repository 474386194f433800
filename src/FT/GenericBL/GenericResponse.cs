using System.Collections.Generic;
using System.Data;

namespace FT.GenericBL
{
    /// <summary>
    /// What a business method answers: whether it succeeded, its data and its messages.
    /// </summary>
    public class GenericResponse
    {
        public bool ResponseStatus { get; set; }
        public DataSet ResponseDataset { get; set; }
        public List<string> Messages { get; } = new List<string>();
    }
}
