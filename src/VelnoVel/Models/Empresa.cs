/*
 * Company record with its key, name and trade name.
 */
namespace VelnoVel.Models
{
    public class Empresa{
        public int EmpresaId {get; set;}
        public string Nome {get; set;} = "";
        public string Fantasia {get; set;} = "";
    }
}
