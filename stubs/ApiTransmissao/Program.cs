// Stand-in for the survey agency's web API, which can't be had here. It takes a questionnaire package
// (a JSON file: Pesquisa, Modelo, Ano, CNPJ, Razao, UF, ULs), keeps its delivery receipt in memory and
// answers it again on request. Start: dotnet run --project stubs/ApiTransmissao (http://localhost:5080).
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.RegularExpressions;

var pesquisas = new[] { "PACXX", "PASXX", "PAICX", "PIAXX", "PRDXX" };
var comprovantes = new ConcurrentDictionary<(string?, string?, string?, string?), Comprovante>();
var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseUrls("http://localhost:5080");
var app = builder.Build();

app.MapPost("/api/transmissao", async (HttpRequest request) =>
{
    var arquivo = request.HasFormContentType ? (await request.ReadFormAsync()).Files["ArquivoPesquisa"] : null;
    if (arquivo == null)
        return Results.BadRequest(new { Mensagem = "Arquivo do questionário (ArquivoPesquisa) não enviado." });

    Pacote? pacote;
    try
    {
        pacote = await JsonSerializer.DeserializeAsync<Pacote>(arquivo.OpenReadStream(), JsonSerializerOptions.Web);
    }
    catch (JsonException)
    {
        return Results.BadRequest(new { Mensagem = "Pacote do questionário ilegível." });
    }

    if (pacote == null || !Regex.IsMatch(pacote.CNPJ ?? "", @"^\d{14}$"))
        return Results.BadRequest(new { Mensagem = "Pacote do questionário sem um CNPJ de 14 dígitos." });
    if (!pesquisas.Contains(pacote.Pesquisa))
        return Results.BadRequest(new { Mensagem = $"Pesquisa desconhecida: {pacote.Pesquisa}." });
    if (string.IsNullOrWhiteSpace(pacote.Ano))
        return Results.BadRequest(new { Mensagem = "Pacote do questionário sem o ano." });

    var comprovante = new Comprovante(DateTime.Now, arquivo.FileName.Trim('"'), pacote.Pesquisa!, pacote.UF, pacote.Ano,
        pacote.CNPJ!, pacote.Razao, pacote.ULs ?? [], $"Questionário {pacote.Modelo} recebido pelo órgão de pesquisas.");
    comprovantes[(pacote.Ano, pacote.CNPJ, pacote.Pesquisa, pacote.Modelo)] = comprovante;
    return Results.Ok(comprovante);
});

app.MapPost("/api/comprovante", (Consulta consulta) =>
    comprovantes.TryGetValue((consulta.Ano, consulta.Cnpj, consulta.Pesquisa, consulta.Modelo), out var comprovante)
        ? Results.Ok(comprovante)
        : Results.NotFound(new { Mensagem = "Nenhum comprovante de entrega encontrado para este questionário." }));

app.Run();

record Pacote(string? Pesquisa, string? Modelo, string? Ano, string? CNPJ, string? Razao, string? UF, string[]? ULs);

record Consulta(string? Ano, string? Cnpj, string? Pesquisa, string? Modelo);

record Comprovante(DateTime Data, string Arquivo, string Pesquisa, string? UF, string Ano, string CNPJ, string? Razao,
    string[] ULs, string Mensagem);
