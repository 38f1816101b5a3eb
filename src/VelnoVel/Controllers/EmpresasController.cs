/*
 * Read-only endpoints over the companies table through the main context: one lists every company,
 * one fetches a company by key, and both return 404 with a text message when nothing is found.
 */
using VelnoVel.Configurations;
using VelnoVel.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace VelnoVel.Controllers{

    [Route("api/empresas")]
    [ApiController]
    public class EmpresasController : ControllerBase{

        private readonly ContextDataBase _context;

        public EmpresasController(ContextDataBase context){
            _context = context;
        }

        [HttpGet]
        public async Task<ActionResult<IEnumerable<Empresa>>> GetEmpresas(){ 

            // Guards against a null DbSet; an empty table still returns 200 with an empty list.
            if(_context.Empresas == null){
                return NotFound("Nenhuma empresa encontrada");
            }

            return await _context.Empresas.ToListAsync();

        }

        [HttpGet("{id}")]
        public async Task<ActionResult<Empresa>> GetEmpresa(int id){ 
            // FindAsync searches by the EmpresaId key, checking entities already tracked by this
            // context before querying.
            var empresa = await _context.Empresas.FindAsync(id);
            
            if (empresa == null){
                return NotFound("Empresa não encontrada");
            }

            return empresa;

        }

    }

}
