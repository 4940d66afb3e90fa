Set name = world
Echo "Hello, {name}"
Echo Script {%1} got {%2}
