namespace ImageFx {
	using System.Runtime.InteropServices.ComTypes;
	using System.Runtime.CompilerServices;
}
