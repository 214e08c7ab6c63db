// Stand-in for the web server (placeholder until the server replacement is written).
static class Program { static void Main() { } }
