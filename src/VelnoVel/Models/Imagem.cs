/*
 * Image row holding the raw bytes and a hash.
 */
namespace VelnoVel.Models
{
    
    public class Imagem{
        public int IdImagem {get; set;}
        public byte[]? ImagemBlob {get; set;}
        public int HashImagem {get; set;}
    }
}
