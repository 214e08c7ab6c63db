// Espacios de nombres de TacoApp que importan algunos scripts; los tipos viven en el global.
namespace TacoApp.Dominio {
}

namespace TacoApp.Servicios.Web {
}
