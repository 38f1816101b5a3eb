/*
 * Integration tests that start the API in memory through WebApplicationFactory and seed two
 * EMPRESAS rows over a direct Firebird connection before each test, deleting them after. They
 * check the list and single-company endpoints, the Swagger document, and that the EF context can
 * track two products sharing one company instance. xUnit builds a new class instance per test, so
 * the constructor and Dispose wrap every test, while the factory is shared by the whole class.
 */
using System.Net;
using FirebirdSql.Data.FirebirdClient;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using VelnoVel.Configurations;
using VelnoVel.Models;
using Xunit;

namespace VelnoVel.Tests
{
    // Passa pelo Program.cs como ele monta a API, contra o Firebird que stubs/firebird.sh inicia.
    public class EmpresasTests : IClassFixture<WebApplicationFactory<Program>>, IDisposable
    {
        /// <summary>
        /// Seeding and cleanup go through this connection and not through the API, so it has to
        /// reach the same database the application reads, or the endpoints won't see rows 9001 and
        /// 9002.
        /// </summary>
        private const string Banco = "database=DALNENIX.FDB;DataSource=localhost;Charset=UTF8;user=SYSDBA;password=YOUR_DB_PASSWORD";
        private readonly WebApplicationFactory<Program> _fabrica;
        private readonly HttpClient _cliente;

        public EmpresasTests(WebApplicationFactory<Program> fabrica){
            _fabrica = fabrica;
            _cliente = fabrica.CreateClient();
            // Firebird's update or insert matches on the primary key, so leftover rows from an
            // earlier interrupted run are overwritten instead of failing with a duplicate key. The
            // values are positional, in the table's column order.
            Executar("update or insert into EMPRESAS values (9001, 'Empresa Teste Um Ltda', 'Teste Um')");
            Executar("update or insert into EMPRESAS values (9002, 'Empresa Teste Dois SA', 'Teste Dois')");
        }

        public void Dispose() => Executar("delete from EMPRESAS where EMPRESA in (9001, 9002)");

        /// <summary>
        /// Each call opens and disposes its own connection, kept apart from the EF context the
        /// application uses.
        /// </summary>
        private static void Executar(string sql){
            using var conexao = new FbConnection(Banco);
            conexao.Open();
            using var comando = new FbCommand(sql, conexao);
            comando.ExecuteNonQuery();
        }

        [Fact]
        public async Task ListaAsEmpresas(){
            var corpo = await _cliente.GetStringAsync("/api/empresas");

            // Contains is used rather than Equal because the table may hold other companies. The
            // expected text fixes the camelCase property names and their order in the JSON.
            Assert.Contains("{\"empresaId\":9001,\"nome\":\"Empresa Teste Um Ltda\",\"fantasia\":\"Teste Um\"}", corpo);
            Assert.Contains("{\"empresaId\":9002,\"nome\":\"Empresa Teste Dois SA\",\"fantasia\":\"Teste Dois\"}", corpo);
        }

        [Fact]
        public async Task RetornaUmaEmpresaOu404(){
            var corpo = await _cliente.GetStringAsync("/api/empresas/9002");
            // Id 9999 is assumed absent from the table; the 404 body is checked as plain text, not
            // JSON.
            var resposta = await _cliente.GetAsync("/api/empresas/9999");

            Assert.Equal("{\"empresaId\":9002,\"nome\":\"Empresa Teste Dois SA\",\"fantasia\":\"Teste Dois\"}", corpo);
            Assert.Equal(HttpStatusCode.NotFound, resposta.StatusCode);
            Assert.Equal("Empresa não encontrada", await resposta.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task SwaggerListaAsRotas(){
            var corpo = await _cliente.GetStringAsync("/swagger/v1/swagger.json");

            Assert.Contains("\"/api/empresas\"", corpo);
            Assert.Contains("\"/api/empresas/{id}\"", corpo);
        }

        [Fact]
        public void RastreiaVariosProdutosDaMesmaEmpresa(){
            // The context is resolved inside a new scope because it is registered per scope;
            // SaveChanges is never called, so nothing reaches the database.
            using var escopo = _fabrica.Services.CreateScope();
            var contexto = escopo.ServiceProvider.GetRequiredService<ContextDataBase>();
            var empresa = new Empresa { EmpresaId = 9001 };

            // Both products reference the same Empresa instance, so the tracker holds a single
            // entry for key 9001. Two different instances with that key would throw an identity
            // conflict.
            contexto.Attach(new Produto { EmpresaId = 9001, Codigo = 1, Empresa = empresa });
            contexto.Attach(new Produto { EmpresaId = 9001, Codigo = 2, Empresa = empresa });

            // Attach marks entities whose keys are set as Unchanged rather than Added.
            Assert.All(contexto.ChangeTracker.Entries<Produto>(), p => Assert.Equal(EntityState.Unchanged, p.State));
            Assert.Equal(2, contexto.ChangeTracker.Entries<Produto>().Count());
        }
    }
}
