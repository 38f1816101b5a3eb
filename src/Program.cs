/*
 * Reads the API port, database host and database folder from an XML file in the application's base
 * directory, then builds a web host on that port. It registers two Firebird-backed EF Core
 * contexts (a main file and an auxiliary file), controllers, Swagger, a Windows service name and a
 * hosted background service. The config values must be read before the URLs, Kestrel options and
 * connection strings are built from them. At run time Swagger is enabled only in development, the
 * GET-only CORS policy is applied and controllers are mapped.
 */
using System.Xml;
using VelnoVel.Configurations;
using Microsoft.EntityFrameworkCore;

var SpecificPolicy = "_SpecificPolicy";
var builder = WebApplication.CreateBuilder(args);

builder.Services.AddCors(options =>
{
    options.AddPolicy(name: SpecificPolicy, policy =>
    {
        // Only the GET method is allowed; no origins or headers are configured on this policy.
        policy.WithMethods("GET");
    }); 
});

// Caminho absoluto do arquivo XML
string caminhoArquivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VelnoVel.config.xml");

XmlDocument doc = new();
    doc.Load(caminhoArquivo);


    // Each XPath looks for an entry child of the root with the given key; a missing entry or root
    // yields null rather than throwing.
    string? portaApi = doc.DocumentElement?.SelectSingleNode("entry[@key='porta-api']")?.InnerText;
    string? servidorBancoDados = doc.DocumentElement?.SelectSingleNode("entry[@key='servidor-banco-dados']")?.InnerText;
    string? pastaBancoDados = doc.DocumentElement?.SelectSingleNode("entry[@key='pasta-banco-dados']")?.InnerText;

    // Ensures the folder ends with a backslash so the file name can be appended directly, e.g.
    // "D:\db" becomes "D:\db\" and then "D:\db\DALNENIX.FDB".
    if (!string.IsNullOrEmpty(pastaBancoDados) && !pastaBancoDados.EndsWith("\\"))
    {
        pastaBancoDados += "\\";
    }
    builder.WebHost.UseUrls($"http://{servidorBancoDados}:{portaApi}");

    builder.Services.AddControllers();
    builder.Services.AddDbContext<ContextDataBase>(opt =>
        opt.UseFirebird($"database={pastaBancoDados}DALNENIX.FDB;DataSource={servidorBancoDados};Dialect=3;Charset=UTF8;Pooling=false;user=SYSDBA;password=YOUR_DB_PASSWORD")
    );
    builder.Services.AddDbContext<ContextDataBaseAuxiliar>(opt =>
        opt.UseFirebird($"database={pastaBancoDados}CELTAAUXILIAR.FDB;DataSource={servidorBancoDados};Dialect=3;Charset=UTF8;Pooling=false;user=SYSDBA;password=YOUR_DB_PASSWORD")
    );
    builder.Services.AddEndpointsApiExplorer();
    builder.Services.AddSwaggerGen();

    builder.Services.AddWindowsService(configure =>
    {
        configure.ServiceName = "VelnoVel";
    });
    builder.Services.AddHostedService<App.VelnoVel.DalnenixService.DalnenixService>();

    builder.WebHost.UseKestrel(options =>
    {
        // Força o Kestrel a escutar em todas as interfaces
        options.ListenAnyIP(int.Parse(portaApi)); 
    });

var app = builder.Build();

    if (app.Environment.IsDevelopment())
    {
        app.UseSwagger();
        app.UseSwaggerUI(); 
    }

    app.UseCors(SpecificPolicy);

    app.MapControllers();

    app.Run();
