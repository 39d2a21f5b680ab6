using System.Runtime.CompilerServices;

// テスト(tests/LicenseTools.Tests)から Models の内部クラスを呼ぶため
[assembly: InternalsVisibleTo("LicenseTools.Tests")]
