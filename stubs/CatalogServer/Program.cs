// Stand-in for the catalog's web server (the web API and its files can't be had), on 127.0.0.1 with --urls.
// GET /api/product.php?category_id=N or ?id=N answers from products.json; any other path is the file at that
// path under the data folder (--data, else its own data/). Proxied requests are answered whatever host they name.
using System.Text.Json.Nodes;
using Microsoft.Extensions.FileProviders;

CatalogServer.Create(args).Run();

public static class CatalogServer {
	public static WebApplication Create (string[] args) {
		var app = WebApplication.CreateBuilder(args).Build();
		string data = Path.GetFullPath(app.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "data"));
		app.MapGet("/api/product.php", (string category_id, string id) => {
			var products = JsonNode.Parse(File.ReadAllText(Path.Combine(data, "products.json"))).AsArray()
				.OrderBy(p => int.Parse((string)p["id"])).ToList();
			if (id == null)
				return Results.Json(products.Where(p => (string)p["category"] == category_id));
			var product = products.FirstOrDefault(p => (string)p["id"] == id);
			return product == null ? Results.NotFound() : Results.Json(product);
		});
		app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(data), ServeUnknownFileTypes = true });
		return app;
	}
}
