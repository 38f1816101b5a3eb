/*
 * Product and commercial-unit models loaded through the main context. Fields marked JsonIgnore are
 * kept out of API responses, including the unit's back-reference to its product, which also stops
 * a product-to-unit cycle during serialization. Two computed members derive values from loaded
 * data: a unit's stock in its own unit and a product's default unit. Both depend on the related
 * rows being loaded.
 */
using System.Text.Json.Serialization;

namespace VelnoVel.Models{

    public class UnidadeComercial{

        [JsonIgnore] 
        public int UCEmpresa{get; set;}
        
        [JsonIgnore] // Apenas para uso interno
        public int UCProdutoCodigo{get; set;}
        
        public string CodigoBarras {get; set;} = "";
        public string Unidade {get; set;} = "";
        public double Fator {get; set;} 
        

        public double Preco {get; set;}
        public bool Padrao {get; set;}

        public bool EhPromocao {get; set;}
        public double PromocaoPreco {get; set;}
        /// <summary>
        /// Converts stock held in stock units into this unit, e.g. 120 available with Fator 12
        /// gives 10; double division gives Infinity or NaN when Fator is 0.
        /// </summary>
        public double Estoque => (this.Produto.EstoqueDisponivel / this.Fator);

        [JsonIgnore] // Apenas para uso interno
        public Produto Produto { get; set; } = new Produto();
    }

    public class Produto{
        [JsonIgnore] // Apenas para uso interno
        public int EmpresaId {get; set;}
        public Empresa Empresa {get; set;}
        
        public int Codigo {get; set;}
        public string CodigoBarras {get; set;} = "";
        public string Descricao {get; set;} = "";
        public double EstoqueDisponivel {get; set;}

        [JsonIgnore] // Apenas para uso interno
        public bool Inativo {get; set;} 

        public string UnidadeEstoque {get; set;} = "";
        /// <summary>
        /// Starts empty, so UnidadePadrao returns null when no units are loaded.
        /// </summary>
        public ICollection<UnidadeComercial> UnidadesComerciais { get; set; } = new List<UnidadeComercial>();

        /// <summary>
        /// The first unit flagged Padrao wins and stops the loop. Otherwise the last unit whose
        /// name equals UnidadeEstoque is kept, or null if none match. Example: units CX, UN
        /// (matching UnidadeEstoque) and PCT flagged Padrao yield UN, which is then replaced by
        /// PCT.
        /// </summary>
        public UnidadeComercial UnidadePadrao {
            get {
                UnidadeComercial UCReturn = null;
                foreach (UnidadeComercial uc in UnidadesComerciais){
                    if (uc.Padrao){
                        UCReturn = uc;
                        break;
                    }
                    if (uc.Unidade.Equals(UnidadeEstoque)){
                        UCReturn = uc;
                    }
                }
                return UCReturn;
            }
        }
    }

    public class ProdutoImagens{
        public int Empresa {get; set;}
        public int Codigo {get; set;}
        public int IdImagem {get; set;}
        public int OrdemImagem {get; set;}
    }

}
