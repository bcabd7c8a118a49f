/*
 * Builds the MAUI app. On Mac Catalyst 16 or later, Entry controls get WorkaroundMauiTextField as
 * their native view. MyBox is bound to MyBoxHandler, and the two OpenSans font files are
 * registered under aliases.
 */
using Microsoft.Maui.Controls.Hosting;
using Microsoft.Maui.Hosting;
using Microsoft.Maui.Controls.Handlers.Items;
using UIKit;
using Microsoft.Maui.Platform;
using Microsoft.Maui.Controls.Handlers;
using Microsoft.Maui.Handlers;
using LanveNor.Ui.Control;
using CoreGraphics;
using LanveNor.Ui.Common;
using LanveNor.Ui.Forms.PrintDefine;

namespace LanveNor.Ui;

public static class MauiProgram
{
	public static MauiApp CreateMauiApp()
	{
		if (OperatingSystem.IsMacCatalystVersionAtLeast(16))
		{
			// Set before the builder runs, so Entry handlers created afterwards use this factory.
			EntryHandler.PlatformViewFactory = handler => new WorkaroundMauiTextField();
		}

		var builder = MauiApp.CreateBuilder();

		builder
			.UseMauiApp<App>()
			.ConfigureMauiHandlers(handlers =>
			{
				handlers.AddHandler<MyBox, MyBoxHandler>();
				// ここでコントロールの作成に使われるハンドラーをオーバーライドして独自のネイティブコントロールを設定できます。
				// 例: MyControl コントロールで カスタムハンドラー(MyControlHandler.cs)を使用するように設定
				// 参照先→ https://learn.microsoft.com/ja-jp/dotnet/maui/user-interface/handlers/customize?view=net-maui-8.0
			})
			.ConfigureFonts(fonts =>
			{
				fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
				fonts.AddFont("OpenSans-Semibold.ttf", "OpenSansSemibold");
			});

		return builder.Build();
	}
}
