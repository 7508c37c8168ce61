-- Run by xClientProxy.Reload when the client reconnects: the game's modules are loaded again here.
print("[lua] reload")
