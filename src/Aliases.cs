// One real type per family; the other names the code uses for it are aliases here.

// Fixed-point scalar, vectors, rectangle, timer

// World and screen elements

// Battle

// Services
