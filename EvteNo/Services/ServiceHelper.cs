using Microsoft.Extensions.DependencyInjection;
using System;

namespace EvteNo.Services;

// Helper global para resolver dependencias (DI) en tiempo de ejecución
public static class ServiceHelper
{
	// Acceso al proveedor de servicios registrado en la app
	public static IServiceProvider Services =>
		Microsoft.Maui.Controls.Application.Current?.Handler?.MauiContext?.Services
		?? throw new InvalidOperationException("ServiceProvider no disponible todavía.");

	// Devuelve un servicio obligatorio (falla si no está registrado)
	public static T GetRequiredService<T>() where T : notnull => Services.GetRequiredService<T>();

	// Intenta obtener un servicio (puede devolver null si no está)
	public static T? GetService<T>() where T : class => Services.GetService<T>();
}
